<?xml version="1.0" encoding="utf-8"?>
<LD>
  <leftPowerRail localId="1" height="80"><position x="20" y="20"/><connectionPointOut formalParameter="none"/></leftPowerRail>
  <contact localId="2"><position x="80" y="40"/><connectionPointIn><connection refLocalId="1"/></connectionPointIn><variable>Start</variable></contact>
  <coil localId="3"><position x="220" y="40"/><connectionPointIn><connection refLocalId="2"/></connectionPointIn><variable>Lamp</variable></coil>
  <rightPowerRail localId="4" height="80"><position x="320" y="20"/><connectionPointIn><connection refLocalId="3"/></connectionPointIn></rightPowerRail>
</LD>
