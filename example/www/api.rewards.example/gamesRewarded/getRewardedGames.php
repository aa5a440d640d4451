Rally Heroes;com.example.rally;http://api.rewards.example/images/rally.png;http://store.example.com/rally
Kart Party;com.example.kart;http://api.rewards.example/images/kart.png;http://store.example.com/kart
